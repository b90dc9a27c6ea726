/*
 * Adds a DB2 form to the assignment-option rule: a single DEFAULT or CONSTANT keyword, which
 * AssignConstant turns into a Db2AssignConstant. AssignmentOption tries that form first on a child
 * fragment and commits the cursor if it succeeds. If it fails, the cursor is reset to its root and
 * the same input goes to the base rule. Each success path calls SyncParent before returning, and
 * each failure path undoes its Save.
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
    /// If AssignConstant fails, the Rollback drops its Save and Reset(root) rewinds the cursor, so
    /// the base rule sees the input exactly as it arrived.
    /// </summary>
    protected override ISqlColumnDefinitionOption AssignmentOption(in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
      var c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
      var root = 0;
      var constantResult = (Db2AssignConstant)null;
      var constant = (Db2AssignConstant)null;
      if (s.MλAlloc(ref c))
      {
        root = c.c.RootIndex;
        c.c.Save();
        {
          var λ = this;
          var fr = c.c.CreateFragment();
          constantResult = λ.AssignConstant(fr);
        }
        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(constantResult))
        {
          c.c.Rollback();
        }
        else
        {
          c.c.Sync();
          c.c.Commit();
          constant = constantResult;
          goto L0;
        }
      }
      c.c.Reset(root);
      goto L1;
    L0:
      c.c.SyncParent();
      return constant;
    L1:
      return base.AssignmentOption(in s);
    }

    protected virtual Db2AssignConstant AssignConstant(in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
      var c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
      var flags = (uint)0;
      var root = 0;
      var keyword = (Zenletia.Parsers.Coco.Token)null;
      if (!s.MλAlloc(ref c)) goto L5;
      root = c.c.RootIndex;
      if (!c.c.MoveNext()) goto L2;
      c.c.Save();
      // Bit 0 marks that CONSTANT has been tried. When DEFAULT fails, L1 tests the same token once
      // more as CONSTANT, and a second pass through L1 goes straight to Rollback.
      flags &= ~(1u << 0);
      if (c.c.Value is null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._DEFAULT, this, default(RObjectType)))
      {
        MλFailed(c.c.Value);
        goto L1;
      }
      MλMatched(c.c.Value);
    L0:
      keyword = c.c.Value;
      goto L4;
    L1:
      if ((flags & (1 << 0)) == 0)
      {
        flags |= (1 << 0);
        if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._CONSTANT, this, default(RObjectType)))
        {
          MλMatched(c.c.Value);
          goto L0;
        }
        MλFailed(c.c.Value);
      }
      // Neither keyword matched: the Save is discarded and the cursor returns to its root, so the
      // null result consumes nothing.
      c.c.Rollback();
    L2:
      c.c.Reset(root);
      goto L5;
    L3:
      c.c.Restore();
      goto L1;
    L4:
      c.c.SyncParent();
      return CreateAssignConstant(keyword);
    L5:
      return null;
    }
  }
}
