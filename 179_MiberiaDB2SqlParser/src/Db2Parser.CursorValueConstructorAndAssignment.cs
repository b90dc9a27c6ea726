/*
 * Parses a DB2 cursor value constructor and the local-variable assignment that uses it.
 * CursorValueConstructor reads an optional '(', an optional sensitivity, CURSOR, an optional
 * parameter container, an optional holdability, FOR, a query or name from CursorSetQueryOrName,
 * and an optional ')'. It succeeds only when the parentheses are both present or both absent.
 * LocalVariableAssignExpression requires AssignmentOption followed by that constructor and
 * otherwise hands the input to the base rule.
 */
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.DB2.Sql.Ast;
using FailTest = Zenletia.Matchine.Runtime.FailTest;

namespace Miberia.DB2.Sql.Parser
{
  public partial class Db2Parser : SqlParser
  {
    /// <summary>
    /// Each optional part owns one flags bit (4 '(', 3 sensitivity, 2 parameters, 1 holdability, 0
    /// ')') and a saved copy of its variable. A failure jumps to the label of the nearest earlier
    /// optional whose bit is clear. That label sets the bit, restores the cursor to before the
    /// part, puts back the saved value and resumes after it, so the part is skipped. A label whose
    /// bit is already set rolls back its Save and falls through to the next outer one. L9 with bit
    /// 4 set resets to the root and returns null.
    /// </summary>
    protected virtual Db2CursorValueConstructor CursorValueConstructor(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
    {
      var c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
      var flags = (uint)0;
      var sliceStart = 0;
      var root = 0;
      var lpar = (Zenletia.Parsers.Coco.Token)null;
      var sensitivityResult = (SqlCursorSensitivity)null;
      var sensitivity = (SqlCursorSensitivity)null;
      var cursorToken = (Zenletia.Parsers.Coco.Token)null;
      var parametersResult = (Db2CursorParameterContainer)null;
      var parameters = (Db2CursorParameterContainer)null;
      var holdabilityResult = (SqlCursorHoldability)null;
      var holdability = (SqlCursorHoldability)null;
      var forToken = (Zenletia.Parsers.Coco.Token)null;
      var queryResult = (SqlCursorSetQueryOrName)null;
      var query = (SqlCursorSetQueryOrName)null;
      var slice = default(Slice<Zenletia.Parsers.Coco.Token>);
      var rpar = (Zenletia.Parsers.Coco.Token)null;
      var savedRpar = rpar;
      var savedHoldability = holdability;
      var savedParameters = parameters;
      var savedSensitivity = sensitivity;
      var savedLpar = lpar;
      // If the fragment cannot be allocated, the rule jumps straight to L13 and returns null.
      if (!s.MλAlloc(ref c)) goto L13;
      root = c.c.RootIndex;
      c.c.Save();
      if (!c.c.MoveNext())
      {
        // No token at all: the '(' counts as already skipped and parsing continues at L0, where
        // the required CURSOR later fails.
        flags |= (1 << 4);
      }
      else
      {
        flags &= ~(1u << 4);
        savedLpar = lpar;
        if (c.c.Value is null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType)))
        {
          MλFailed(c.c.Value);
          goto L9;
        }
        MλMatched(c.c.Value);
        lpar = c.c.Value;
      }
    L0:
      c.c.Save();
      // Each optional part clears its own bit when it is reached. So after an outer part is
      // skipped and parsing resumes, the inner optional parts are again tried both with and
      // without.
      flags &= ~(1u << 3);
      savedSensitivity = sensitivity;
      c.c.Save();
      {
        var λ = this;
        var fr = c.c.CreateFragment();
        sensitivityResult = λ.CursorSensitivity(ref fr);
      }
      if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(sensitivityResult))
      {
        c.c.Rollback();
        goto L8;
      }
      c.c.Sync();
      c.c.Commit();
      sensitivity = sensitivityResult;
    L1:
      if (!c.c.MoveNext()) goto L8;
      if (c.c.Value is null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._CURSOR, this, default(RObjectType)))
      {
        MλFailed(c.c.Value);
        goto L8;
      }
      MλMatched(c.c.Value);
      cursorToken = c.c.Value;
      c.c.Save();
      flags &= ~(1u << 2);
      savedParameters = parameters;
      c.c.Save();
      {
        var λ = this;
        var fr = c.c.CreateFragment();
        parametersResult = λ.CursorParameterContainer(fr);
      }
      if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parametersResult))
      {
        c.c.Rollback();
        goto L7;
      }
      c.c.Sync();
      c.c.Commit();
      parameters = parametersResult;
    L2:
      c.c.Save();
      flags &= ~(1u << 1);
      savedHoldability = holdability;
      c.c.Save();
      {
        var λ = this;
        var fr = c.c.CreateFragment();
        holdabilityResult = λ.CursorHoldability(ref fr);
      }
      if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(holdabilityResult))
      {
        c.c.Rollback();
        goto L6;
      }
      c.c.Sync();
      c.c.Commit();
      holdability = holdabilityResult;
    L3:
      if (!c.c.MoveNext()) goto L6;
      if (c.c.Value is null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._FOR, this, default(RObjectType)))
      {
        MλFailed(c.c.Value);
        goto L6;
      }
      MλMatched(c.c.Value);
      forToken = c.c.Value;
      c.c.Save();
      {
        var λ = this;
        var fr = c.c.CreateFragment();
        queryResult = λ.CursorSetQueryOrName(ref fr);
      }
      if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(queryResult))
      {
        c.c.Rollback();
        goto L6;
      }
      c.c.Sync();
      c.c.Commit();
      query = queryResult;
      sliceStart = c.c.RootIndex + 1;
      c.c.Save();
      if (!c.c.MoveNext())
      {
        flags |= (1 << 0);
      }
      else
      {
        flags &= ~(1u << 0);
        savedRpar = rpar;
        if (c.c.Value is null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType)))
        {
          MλFailed(c.c.Value);
          goto L5;
        }
        MλMatched(c.c.Value);
        rpar = c.c.Value;
      }
    L4:
      c.c.CreateSlice(sliceStart, ref slice);
      // The parentheses must balance. For CURSOR FOR q ) the first pass matches ')' with no '(',
      // so L5 restores, sets bit 0 and rebuilds with rpar null; that succeeds and leaves the ')'
      // unconsumed. For ( CURSOR FOR q with no ')', every fallback still lacks one parenthesis or,
      // once '(' is dropped, no longer starts with CURSOR, so the rule returns null.
      if (lpar is not null && rpar is not null || lpar is null && rpar is null) goto L18;
    L5:
      if ((flags & (1 << 0)) == 0)
      {
        c.c.Restore();
        flags |= (1 << 0);
        rpar = savedRpar;
        goto L4;
      }
      c.c.Rollback();
    L6:
      if ((flags & (1 << 1)) == 0)
      {
        flags |= (1 << 1);
        c.c.Restore();
        holdability = savedHoldability;
        goto L3;
      }
      c.c.Rollback();
    L7:
      if ((flags & (1 << 2)) == 0)
      {
        flags |= (1 << 2);
        c.c.Restore();
        parameters = savedParameters;
        goto L2;
      }
      c.c.Rollback();
    L8:
      if ((flags & (1 << 3)) == 0)
      {
        flags |= (1 << 3);
        c.c.Restore();
        sensitivity = savedSensitivity;
        goto L1;
      }
      c.c.Rollback();
    L9:
      if ((flags & (1 << 4)) == 0)
      {
        c.c.Restore();
        flags |= (1 << 4);
        lpar = savedLpar;
        goto L0;
      }
      c.c.Rollback();
      c.c.Reset(root);
      goto L13;
    L18:
      c.c.SyncParent();
      return CreateCursorValueConstructor(lpar, sensitivity, cursorToken, parameters, holdability, forToken, query, rpar);
    L13:
      return null;
    }

    /// <summary>
    /// Both parts are required. When the option matches but no constructor follows, the inner
    /// Rollback drops only the constructor's Save. Reset(root) then rewinds past the committed
    /// option before the base rule parses the input.
    /// </summary>
    protected override SqlLocalVariableAssignExpression LocalVariableAssignExpression(in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
      var c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
      var root = 0;
      var optionResult = (ISqlColumnDefinitionOption)null;
      var option = (ISqlColumnDefinitionOption)null;
      var constructorResult = (Db2CursorValueConstructor)null;
      var constructor = (Db2CursorValueConstructor)null;
      if (s.MλAlloc(ref c))
      {
        root = c.c.RootIndex;
        c.c.Save();
        {
          var λ = this;
          var fr = c.c.CreateFragment();
          optionResult = λ.AssignmentOption(ref fr);
        }
        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(optionResult))
        {
          c.c.Rollback();
        }
        else
        {
          c.c.Sync();
          c.c.Commit();
          option = optionResult;
          c.c.Save();
          {
            var λ = this;
            var fr = c.c.CreateFragment();
            constructorResult = λ.CursorValueConstructor(fr);
          }
          if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(constructorResult))
          {
            c.c.Rollback();
          }
          else
          {
            c.c.Sync();
            c.c.Commit();
            constructor = constructorResult;
            goto L0;
          }
        }
      }
      c.c.Reset(root);
      goto L1;
    L0:
      c.c.SyncParent();
      return CreateLocalVariableAssignExpression(option, constructor);
    L1:
      return base.LocalVariableAssignExpression(in s);
    }
  }
}
