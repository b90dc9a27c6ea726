/*
 * Parses RESET and SET clauses, the value that follows a SET parameter name (TO or = with a comma
 * list, or FROM CURRENT), and a BEGIN … END compound statement used as an atomic procedure body.
 * Each rule allocates a cursor over the incoming token fragment and records its root index. It
 * then tries its alternatives in order. On success it syncs and commits nested fragments, syncs
 * the parent and builds a node through a Create or ToAtom factory. On failure it resets to the
 * recorded index and returns null, or a default Choice that callers detect by its null Value.
 */
using System;
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using IL = Zenletia.Matchine.Runtime.MatcherOps;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFailOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using Zenletia.Common.AST;

using Miberia.Pg.Sql.Ast;
using Miberia.AnsiSql.AST;
namespace Miberia.Pg.Sql.Parser
{
  public partial class PgParser : Miberia.AnsiSql.Parser.SqlParser
  {
    /// <summary>
    /// Accepts RESET followed by a Name in two ways: as the RESET token, or as an identifier whose
    /// text equals RESET in any letter case. For example, `reset foo` lexed with an IDENT first
    /// token fails the first choice, passes the OrdinalIgnoreCase test in the second, and returns a
    /// clause whose keyword is that identifier token.
    /// </summary>
    protected virtual PgSetClause ResetClause(in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
      // cursor starts as a default value that MλAlloc fills; if allocation fails, offset is still
      // 0 when the reset below runs.
      var cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
      var offset = 0;
      Fragment<Zenletia.Parsers.Coco.Token> fragment;
      //CHOICE 1: Terminal(RESET) NonTerminal(Name)
      if (s.MλAlloc(ref cursor))
      {
        offset = cursor.c.RootIndex;
        if (cursor.c.MoveNext())
        {
          // A null current token counts as a mismatch and is checked before MλMatch is called.
          if (cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._RESET, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
          {
            MλMatched(cursor.c.Value);
            var resetKeyword = cursor.c.Value;
            //SEQUENCE ELEMENT 2: NonTerminal(Name) 
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            var name = this.Name(ref fragment);
            // A missing name rolls back to the saved state and falls through to the reset and the
            // next choice.
            if (FailOps.MλIsFail(name))
              cursor.c.Rollback();
            else
            {
              // Every success path in these rules ends with SyncParent as the last cursor call
              // before the node is returned, after Sync and Commit when a sub-fragment was opened.
              cursor.c.Sync();
              cursor.c.Commit();
              cursor.c.SyncParent();
              return CreateResetClause(resetKeyword, name);
            }
          }
          else
            MλFailed(cursor.c.Value);
        }
      }
      // Returns the cursor to the recorded index so the identifier choice examines the same first
      // token again.
      cursor.c.Reset(offset);
      //CHOICE 2: identifier spelled RESET, then NonTerminal(Name)
      if (s.MλAlloc(ref cursor))
      {
        offset = cursor.c.RootIndex;
        if (cursor.c.MoveNext())
        {
          if (cursor.c.Value != null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._IDENT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
          {
            MλMatched(cursor.c.Value);
            var resetKeyword = cursor.c.Value;
            // Only the token text decides here; an identifier with other text leaves this choice,
            // and the rule resets and returns null.
            if (resetKeyword.val.Equals("RESET", StringComparison.OrdinalIgnoreCase))
            {
              //SEQUENCE ELEMENT 2: NonTerminal(Name) 
              cursor.c.Save();
              fragment = cursor.c.CreateFragment();
              var name = this.Name(ref fragment);
              if (FailOps.MλIsFail(name))
                cursor.c.Rollback();
              else
              {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return CreateResetClause(resetKeyword, name);
              }
            }
          }
          else
            MλFailed(cursor.c.Value);
        }
      }
      cursor.c.Reset(offset);
      return null;
    }

    /// <summary>
    /// Matches SET followed by a configuration parameter clause. There is a single alternative, so
    /// a failed parameter clause resets the cursor to the start and returns null.
    /// </summary>
    protected virtual PgSetClause SetClause(in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
      var cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
      var offset = 0;
      if (s.MλAlloc(ref cursor))
      {
        offset = cursor.c.RootIndex;
        if (cursor.c.MoveNext())
        {
          if (cursor.c.Value != null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._SET, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
          {
            MλMatched(cursor.c.Value);
            var setKeyword = cursor.c.Value;
            //SEQUENCE ELEMENT 2: NonTerminal(ConfigurationParameterClause) 
            cursor.c.Save();
            var fragment = cursor.c.CreateFragment();
            var parameterClause = this.ConfigurationParameterClause(in fragment);
            if (FailOps.MλIsFail(parameterClause))
              cursor.c.Rollback();
            else
            {
              cursor.c.Sync();
              cursor.c.Commit();
              cursor.c.SyncParent();
              return CreateSetClause(setKeyword, parameterClause);
            }
          }
          else
            MλFailed(cursor.c.Value);
        }
      }
      cursor.c.Reset(offset);
      return null;
    }

    /// <summary>
    /// Reads a Name and then its value part. Both are required; failing either resets the cursor
    /// and returns null.
    /// </summary>
    protected virtual PgConfigurationParameterClause ConfigurationParameterClause(in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
      var cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
      var offset = 0;
      if (s.MλAlloc(ref cursor))
      {
        offset = cursor.c.RootIndex;
        //SEQUENCE ELEMENT 1: NonTerminal(Name) 
        cursor.c.Save();
        var fragment = cursor.c.CreateFragment();
        var name = this.Name(ref fragment);
        if (FailOps.MλIsFail(name))
          cursor.c.Rollback();
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          //SEQUENCE ELEMENT 2: NonTerminal(ExpressionOrCurrentValue) 
          cursor.c.Save();
          fragment = cursor.c.CreateFragment();
          var value = this.ExpressionOrCurrentValue(in fragment);
          if (FailOps.MλIsFail(value))
            cursor.c.Rollback();
          else
          {
            cursor.c.Sync();
            cursor.c.Commit();
            // ExpressionOrCurrentValue signals failure by returning default, so a Choice with a
            // null Value means no value was found. The rule then resets and returns null instead
            // of building a clause.
            if (value.Value != null)
            {
              cursor.c.SyncParent();
              return CreateConfigurationParameterClause(name, value);
            }
          }
        }
      }
      cursor.c.Reset(offset);
      return null;
    }

    /// <summary>
    /// Tries TO or = followed by one or more comma-separated values, and tries FROM CURRENT only if
    /// that fails. For `= a, b`, values ends with two entries and commas with one.
    /// </summary>
    protected virtual Choice<PgAssignmentExpression,PgFromCurrentClause> ExpressionOrCurrentValue(in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
      var cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
      var offset = 0;
      // Both lists start null and are filled by reference by the sequence helper on the TO-or-=
      // path.
      IList<SqlExpr> values = null;
      IList<Zenletia.Parsers.Coco.Token> commas = null;
      Fragment<Zenletia.Parsers.Coco.Token> fragment;
      //CHOICE 1: NonTerminal(ToOrEqualKeyword) followed by a comma separated list of SetExprValue
      if (s.MλAlloc(ref cursor))
      {
        offset = cursor.c.RootIndex;
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        var keyword = this.ToOrEqualKeyword(in fragment);
        if (FailOps.MλIsFail(keyword))
          cursor.c.Rollback();
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          // ToOrEqualKeyword also returns default on failure, so a null Value means neither TO nor
          // = was read.
          if (keyword.Value != null)
          {
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            // The bounds 1 and int.MaxValue require at least one value. The lambda lets the helper
            // call SetExprValue for each element, with COMMA as the separator.
            if (!NullableFailOps.MλIsFail(base.Seq(this, ref fragment, new Zenletia.Common.Tools.Parser.BaseParser.SequenceElementParser<SqlExpr, PgParser>((p, s2) => p.SetExprValue(in s2)), Miberia.AnsiSql.Parser.Tokens._COMMA, ref values, ref commas, false, 1, int.MaxValue)))
            {
              cursor.c.Sync();
              cursor.c.Commit();
              cursor.c.SyncParent();
              return CreateToOrEqualAssignmentExpression(keyword, values, commas);
            }
            // A keyword with no valid value list does not succeed; the list attempt is rolled back
            // and FROM CURRENT is tried from the start.
            cursor.c.Rollback();
          }
        }
      }
      cursor.c.Reset(offset);
      //CHOICE 2: NonTerminal(FromCurrentClause) 
      if (s.MλAlloc(ref cursor))
      {
        offset = cursor.c.RootIndex;
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        var fromCurrent = this.FromCurrentClause(in fragment);
        if (FailOps.MλIsFail(fromCurrent))
          cursor.c.Rollback();
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          cursor.c.SyncParent();
          return fromCurrent;
        }
      }
      cursor.c.Reset(offset);
      // default is this Choice-returning rule's failure value; callers test its Value for null.
      return default;
    }

    /// <summary>
    /// Tries OnOffExpr before the general Expression, so input that OnOffExpr accepts is never
    /// parsed as an ordinary expression.
    /// </summary>
    protected virtual SqlExpr SetExprValue(in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
      var cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
      var offset = 0;
      Fragment<Zenletia.Parsers.Coco.Token> fragment;
      //CHOICE 1: NonTerminal(OnOffExpr) 
      if (s.MλAlloc(ref cursor))
      {
        offset = cursor.c.RootIndex;
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        var onOff = this.OnOffExpr(ref fragment);
        if (FailOps.MλIsFail(onOff))
          cursor.c.Rollback();
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          cursor.c.SyncParent();
          return onOff;
        }
      }
      cursor.c.Reset(offset);
      //CHOICE 2: NonTerminal(Expression) 
      if (s.MλAlloc(ref cursor))
      {
        offset = cursor.c.RootIndex;
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        var expression = this.Expression(ref fragment);
        if (FailOps.MλIsFail(expression))
          cursor.c.Rollback();
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          cursor.c.SyncParent();
          return expression;
        }
      }
      cursor.c.Reset(offset);
      return null;
    }

    /// <summary>
    /// Reads one token: TO becomes a keyword atom and EQ becomes an operator atom. No sub-fragment
    /// is opened, so SyncParent alone precedes the return.
    /// </summary>
    protected virtual Choice<SqlKeyword,SqlOperator> ToOrEqualKeyword(in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
      var cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
      var offset = 0;
      //CHOICE 1: Terminal(TO_) 
      if (s.MλAlloc(ref cursor))
      {
        offset = cursor.c.RootIndex;
        if (cursor.c.MoveNext())
        {
          if (cursor.c.Value != null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._TO_, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
          {
            MλMatched(cursor.c.Value);
            var toKeyword = cursor.c.Value;
            cursor.c.SyncParent();
            return ToAtom(toKeyword, Miberia.AnsiSql.AST.Keyword.To);
          }
          MλFailed(cursor.c.Value);
        }
      }
      cursor.c.Reset(offset);
      //CHOICE 2: Terminal(EQ) 
      if (s.MλAlloc(ref cursor))
      {
        offset = cursor.c.RootIndex;
        if (cursor.c.MoveNext())
        {
          if (cursor.c.Value != null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._EQ, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
          {
            MλMatched(cursor.c.Value);
            var equalSign = cursor.c.Value;
            cursor.c.SyncParent();
            return ToAtom(equalSign, Miberia.AnsiSql.AST.Operator.Equal);
          }
          MλFailed(cursor.c.Value);
        }
      }
      cursor.c.Reset(offset);
      return default;
    }

    /// <summary>
    /// Needs FROM directly followed by CURRENT; when CURRENT is missing, the reset gives the FROM
    /// token back and null is returned.
    /// </summary>
    protected virtual PgFromCurrentClause FromCurrentClause(in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
      var cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
      var offset = 0;
      if (s.MλAlloc(ref cursor))
      {
        offset = cursor.c.RootIndex;
        if (cursor.c.MoveNext())
        {
          if (cursor.c.Value != null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._FROM_, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
          {
            MλMatched(cursor.c.Value);
            var fromKeyword = cursor.c.Value;
            if (cursor.c.MoveNext())
            {
              if (cursor.c.Value != null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._CURRENT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
              {
                MλMatched(cursor.c.Value);
                var currentKeyword = cursor.c.Value;
                cursor.c.SyncParent();
                return CreateFromCurrentClause(fromKeyword, currentKeyword);
              }
              MλFailed(cursor.c.Value);
            }
          }
          else
            MλFailed(cursor.c.Value);
        }
      }
      cursor.c.Reset(offset);
      return null;
    }

    /// <summary>
    /// Wraps a parsed CompoundStat in an atomic procedure body node; if CompoundStat fails, this
    /// rule resets and returns null.
    /// </summary>
    protected virtual PgAtomicProcedureBody AtomicProcedureBody(in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
      var cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
      var offset = 0;
      if (s.MλAlloc(ref cursor))
      {
        offset = cursor.c.RootIndex;
        //SEQUENCE ELEMENT 1: NonTerminal(CompoundStat) 
        cursor.c.Save();
        var fragment = cursor.c.CreateFragment();
        var compoundStat = this.CompoundStat(ref fragment);
        if (FailOps.MλIsFail(compoundStat))
          cursor.c.Rollback();
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          cursor.c.SyncParent();
          return CreateAtomicProcedureBody(compoundStat);
        }
      }
      cursor.c.Reset(offset);
      return null;
    }

    /// <summary>
    /// Parses BEGIN, an optional ATOMIC, zero or more statements, an optional exception handler
    /// section, END and an optional end label. If END is not found, it backtracks in two ways.
    /// First it retries END without the handler section. Then it runs the whole pass again with
    /// ATOMIC treated as absent. The outer loop therefore runs at most twice, and the END loop at
    /// most twice per pass.
    /// </summary>
    protected override SqlCompoundStat CompoundStat(in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
      var cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
      var offset = 0;
      Zenletia.Parsers.Coco.Token beginKeyword = null;
      Zenletia.Parsers.Coco.Token atomicKeyword = null;
      IList<ISqlStatement> statements = null;
      SqlExceptionHandlerSection exceptionHandlers = null;
      Zenletia.Parsers.Coco.Token endKeyword = null;
      SqlName endLabel = null;
      Zenletia.Parsers.Coco.Token colon = null;
      Fragment<Zenletia.Parsers.Coco.Token> fragment;
      // Reached when the fragment cannot be allocated; the block fails with null, as the other
      // rules do.
      if (!s.MλAlloc(ref cursor))
      {
        cursor.c.Reset(offset);
        return null;
      }
      offset = cursor.c.RootIndex;
      //SEQUENCE ELEMENT 1: Terminal(BEGIN) 
      if (!cursor.c.MoveNext())
      {
        cursor.c.Reset(offset);
        return null;
      }
      if (!(cursor.c.Value != null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._BEGIN, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))))
      {
        MλFailed(cursor.c.Value);
        cursor.c.Reset(offset);
        return null;
      }
      MλMatched(cursor.c.Value);
      beginKeyword = cursor.c.Value;
      //SEQUENCE ELEMENT 2: Terminal(ATOMIC) OPTIONAL
      var atomicSkipped = false;
      // The save and backup let a later pass undo a matched ATOMIC. At end of input, ATOMIC is
      // marked skipped without a restore.
      var atomicBackup = atomicKeyword;
      cursor.c.Save();
      if (!cursor.c.MoveNext())
        atomicSkipped = true;
      else if (cursor.c.Value != null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ATOMIC, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
      {
        MλMatched(cursor.c.Value);
        atomicKeyword = cursor.c.Value;
      }
      else
      {
        MλFailed(cursor.c.Value);
        cursor.c.Restore();
        atomicSkipped = true;
        atomicKeyword = atomicBackup;
      }
      // A pass with ATOMIC taken can be followed by one pass without it. A pass that already
      // skipped ATOMIC ends the rule, either with a node or with null.
      while (true)
      {
        //SEQUENCE ELEMENT 3: StatementList(LanguageStatement) 
        var count = statements == null ? 0 : statements.Count;
        while (true)
        {
          cursor.c.Save();
          fragment = cursor.c.CreateFragment();
          var statement = LanguageStatement(ref fragment, SemicolonFollow);
          if (FailOps.MλIsFail(statement))
          {
            cursor.c.Rollback();
            break;
          }
          cursor.c.Sync();
          cursor.c.Commit();
          IL.AddBinding(ref statements, statement);
          count = statements == null ? 0 : statements.Count;
        }
        IL.SetLength(statements, count);
        //SEQUENCE ELEMENT 4: NonTerminal(ExceptionHandlerSection) OPTIONAL
        cursor.c.Save();
        // Two saves are taken here. The inner one is rolled back when the section fails. The outer
        // one lets the END loop return to this point and look for END without the section.
        var handlersSkipped = false;
        var handlersBackup = exceptionHandlers;
        cursor.c.Save();
        fragment = cursor.c.CreateFragment();
        var handlers = ExceptionHandlerSection(ref fragment);
        if (FailOps.MλIsFail(handlers))
        {
          cursor.c.Rollback();
          cursor.c.Restore();
          handlersSkipped = true;
          exceptionHandlers = handlersBackup;
        }
        else
        {
          cursor.c.Sync();
          cursor.c.Commit();
          exceptionHandlers = handlers;
        }
        //SEQUENCE ELEMENT 5: Terminal(END_) 
        var endMatched = false;
        while (true)
        {
          if (cursor.c.MoveNext())
          {
            if (cursor.c.Value != null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._END_, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
            {
              MλMatched(cursor.c.Value);
              endKeyword = cursor.c.Value;
              endMatched = true;
              break;
            }
            MλFailed(cursor.c.Value);
          }
          // A failure with the section already skipped, whether it failed to parse or was dropped
          // on the first try, rolls back and leaves endMatched false.
          if (handlersSkipped)
          {
            cursor.c.Rollback();
            break;
          }
          // The section parsed but END did not follow, so return to just before the section,
          // forget it, and look for END there once more.
          handlersSkipped = true;
          cursor.c.Restore();
          exceptionHandlers = handlersBackup;
        }
        if (endMatched)
        {
          //SEQUENCE ELEMENT 6: NonTerminal(Name) OPTIONAL, not taken when a COLON follows it
          cursor.c.Save();
          // endLabel is still null at this point, because it is only set on the path that returns.
          // For `END lbl:` the restore below hands `lbl` back unconsumed and the block ends
          // without a label.
          var labelBackup = endLabel;
          var keepLabel = false;
          cursor.c.Save();
          fragment = cursor.c.CreateFragment();
          var label = this.Name(ref fragment);
          if (FailOps.MλIsFail(label))
            cursor.c.Rollback();
          else
          {
            cursor.c.Sync();
            cursor.c.Commit();
            endLabel = label;
            // Looks one token past the parsed name without consuming it; if no such token exists,
            // no COLON follows, so the name is kept.
            if (IL.GetRelativeItem(ref cursor.c, 1, ref colon))
            {
              if (colon != null && colon.MλMatch(Miberia.AnsiSql.Parser.Tokens._COLON, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                MλMatched(colon);
              else
              {
                MλFailed(colon);
                keepLabel = true;
              }
            }
            else
              keepLabel = true;
          }
          if (!keepLabel)
          {
            cursor.c.Restore();
            endLabel = labelBackup;
          }
          // Any optional part that did not survive backtracking is passed as null: atomicKeyword,
          // statements, exceptionHandlers or endLabel.
          cursor.c.SyncParent();
          return CreateCompoundStat(beginKeyword, atomicKeyword, statements, exceptionHandlers, endKeyword, endLabel);
        }
        // With ATOMIC already skipped, no alternative remains, so the rule fails and resets to its
        // recorded start.
        if (atomicSkipped)
        {
          cursor.c.Rollback();
          cursor.c.Reset(offset);
          return null;
        }
        // Returns to just before the ATOMIC token and repeats the pass without it, so the
        // statement list starts at that token.
        cursor.c.Restore();
        atomicSkipped = true;
        atomicKeyword = atomicBackup;
      }
    }
  }
}
