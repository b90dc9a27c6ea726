/*
 * Parses two DB2 statements: a procedure declaration and a SET of one or more variable
 * assignments. ProcedureDeclaration reads DECLARE and a PROCEDURE keyword placed before or after
 * the name, then ParameterList and RoutineBody, backtracking over the two possible keyword
 * positions. SetVariable reads SET and passes the rest to the base Seq helper, with
 * SetVariableElement as the item rule and comma as the separator. Neither method falls back to a
 * base rule, so a failed parse yields null.
 */
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.DB2.Sql.Ast;
using System;
using FailTest = Zenletia.Matchine.Runtime.FailTest;

namespace Miberia.DB2.Sql.Parser
{
  public partial class Db2Parser : SqlParser
  {
    /// <summary>
    /// Bit 1 tracks whether a parse without a leading PROCEDURE has been tried, and bit 0 does the
    /// same for a trailing one. When a later step fails, L2 first retries without the trailing
    /// keyword, and L3 then reparses the name without the leading one.
    /// </summary>
    protected virtual Db2ProcedureDeclaration ProcedureDeclaration(in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
      var c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
      var flags = (uint)0;
      var sliceStart = 0;
      var root = 0;
      var declareToken = (Zenletia.Parsers.Coco.Token)null;
      var procedureToken = (Zenletia.Parsers.Coco.Token)null;
      var nameResult = (SqlName)null;
      var name = (SqlName)null;
      var slice = default(Slice<Zenletia.Parsers.Coco.Token>);
      var parametersResult = (SqlParameterList)null;
      var parameters = (SqlParameterList)null;
      var bodyResult = (SqlRoutineBody)null;
      var body = (SqlRoutineBody)null;
      var savedTrailingProcedure = procedureToken;
      var savedLeadingProcedure = procedureToken;
      if (!s.MλAlloc(ref c)) goto L12;
      root = c.c.RootIndex;
      if (!c.c.MoveNext()) goto L4;
      if (c.c.Value is null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._DECLARE, this, default(RObjectType)))
      {
        MλFailed(c.c.Value);
        goto L4;
      }
      MλMatched(c.c.Value);
      declareToken = c.c.Value;
      c.c.Save();
      if (!c.c.MoveNext())
      {
        flags |= (1 << 1);
      }
      else
      {
        flags &= ~(1u << 1);
        savedLeadingProcedure = procedureToken;
        if (c.c.Value is null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._PROCEDURE, this, default(RObjectType)))
        {
          MλFailed(c.c.Value);
          goto L3;
        }
        MλMatched(c.c.Value);
        procedureToken = c.c.Value;
      }
    L0:
      c.c.Save();
      {
        var λ = this;
        var fr = c.c.CreateFragment();
        nameResult = λ.Name(ref fr);
      }
      if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(nameResult))
      {
        c.c.Rollback();
        goto L3;
      }
      c.c.Sync();
      c.c.Commit();
      name = nameResult;
      sliceStart = c.c.RootIndex + 1;
      c.c.Save();
      if (!c.c.MoveNext())
      {
        flags |= (1 << 0);
      }
      else
      {
        flags &= ~(1u << 0);
        // Copies the token matched before the name, if any, so that dropping a failed trailing
        // PROCEDURE at L2 keeps the leading one. If both positions match, the trailing token
        // replaces the leading one in procedureToken.
        savedTrailingProcedure = procedureToken;
        if (c.c.Value is null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._PROCEDURE, this, default(RObjectType)))
        {
          MλFailed(c.c.Value);
          goto L2;
        }
        MλMatched(c.c.Value);
        procedureToken = c.c.Value;
      }
    L1:
      c.c.CreateSlice(sliceStart, ref slice);
      // At least one PROCEDURE is required. For DECLARE p followed by parameters, procedureToken
      // stays null, both fallbacks keep it null, and the rule ends at L4 with null.
      if (procedureToken is not null)
      {
        c.c.Save();
        {
          var λ = this;
          var fr = c.c.CreateFragment();
          parametersResult = λ.ParameterList(ref fr);
        }
        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parametersResult))
        {
          c.c.Rollback();
        }
        else
        {
          c.c.Sync();
          c.c.Commit();
          parameters = parametersResult;
          c.c.Save();
          {
            var λ = this;
            var fr = c.c.CreateFragment();
            bodyResult = λ.RoutineBody(ref fr);
          }
          if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(bodyResult))
          {
            c.c.Rollback();
          }
          else
          {
            c.c.Sync();
            c.c.Commit();
            body = bodyResult;
            goto L9;
          }
        }
      }
    L2:
      if ((flags & (1 << 0)) == 0)
      {
        c.c.Restore();
        flags |= (1 << 0);
        procedureToken = savedTrailingProcedure;
        goto L1;
      }
      c.c.Rollback();
    L3:
      if ((flags & (1 << 1)) == 0)
      {
        c.c.Restore();
        flags |= (1 << 1);
        procedureToken = savedLeadingProcedure;
        goto L0;
      }
      c.c.Rollback();
    L4:
      c.c.Reset(root);
      goto L12;
    L9:
      c.c.SyncParent();
      return CreateProcedureDeclaration(declareToken, procedureToken, name, parameters, body);
    L12:
      return null;
    }

    protected virtual Db2SetVariable SetVariable(in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
      var c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
      var root = 0;
      var setToken = (Zenletia.Parsers.Coco.Token)null;
      var elements = (System.Collections.Generic.IList<ISqlSetBody>)null;
      var commas = (System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token>)null;
      if (s.MλAlloc(ref c))
      {
        root = c.c.RootIndex;
        if (c.c.MoveNext())
        {
          if (c.c.Value is null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._SET, this, default(RObjectType)))
          {
            MλFailed(c.c.Value);
          }
          else
          {
            MλMatched(c.c.Value);
            setToken = c.c.Value;
            c.c.Save();
            {
              var fr = c.c.CreateFragment();
              // The values 1 and int.MaxValue are passed to Seq as bounds on the number of
              // elements, so a SET with no valid element fails here. On success, Seq fills
              // elements and commas through their ref arguments.
              if (!FailTest.Nullable.MatcherOps.MλIsFail(base.Seq<ISqlSetBody, Db2Parser>(this, ref fr, (Db2Parser p, Fragment<Zenletia.Parsers.Coco.Token> s2) => p.SetVariableElement(in s2), Miberia.AnsiSql.Parser.Tokens._COMMA, ref elements, ref commas, false, 1, int.MaxValue)))
              {
                c.c.Sync();
                c.c.Commit();
                goto L0;
              }
            }
            c.c.Rollback();
          }
        }
      }
      // A missing SET, a failed element list and a failed allocation all end here, rewinding to
      // the root so that nothing is consumed.
      c.c.Reset(root);
      goto L1;
    L0:
      c.c.SyncParent();
      return CreateSetVariable(setToken, elements, commas);
    L1:
      return null;
    }
  }
}
