/*
 * Overrides the cursor-returnability rule to accept WITH RETURN, optionally followed by TO CALLER
 * or TO CLIENT. WITH and RETURN are both required; if either is missing, the cursor is reset to
 * its root and the base rule parses the input instead. The TO part is kept or dropped as one unit.
 * When TO is absent, or the word after it is neither CALLER nor CLIENT, the cursor is restored to
 * just after RETURN. The node is then built with null toToken and returnTarget, and those tokens
 * stay unconsumed.
 */
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.DB2.Sql.Ast;

namespace Miberia.DB2.Sql.Parser
{
  public partial class Db2Parser : SqlParser
  {
    protected override SqlCursorReturnability CursorReturnability(in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
      var c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
      var flags = (uint)0;
      var root = 0;
      var withToken = (Zenletia.Parsers.Coco.Token)null;
      var returnToken = (Zenletia.Parsers.Coco.Token)null;
      var toToken = (Zenletia.Parsers.Coco.Token)null;
      var returnTarget = (Zenletia.Parsers.Coco.Token)null;
      var saved = (ad<Zenletia.Parsers.Coco.Token, Zenletia.Parsers.Coco.Token>)null;
      if (!s.MλAlloc(ref c)) goto L7;
      root = c.c.RootIndex;
      if (!c.c.MoveNext()) goto L3;
      if (c.c.Value is null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._WITH, this, default(RObjectType)))
      {
        MλFailed(c.c.Value);
        goto L3;
      }
      MλMatched(c.c.Value);
      withToken = c.c.Value;
      if (!c.c.MoveNext()) goto L3;
      if (c.c.Value is null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RETURN, this, default(RObjectType)))
      {
        MλFailed(c.c.Value);
        goto L3;
      }
      MλMatched(c.c.Value);
      returnToken = c.c.Value;
      // This Save marks the point just after RETURN. The cursor is restored to it when no token
      // follows, and again in L2 when the TO clause is dropped.
      c.c.Save();
      if (!c.c.MoveNext())
      {
        c.c.Restore();
        flags |= (1 << 1);
        goto L5;
      }
      flags &= ~(1u << 1);
      // Keeps the values toToken and returnTarget had before the TO clause, both still null here,
      // so that L2 can put them back when the clause is abandoned.
      saved = new ad<Zenletia.Parsers.Coco.Token, Zenletia.Parsers.Coco.Token>(returnTarget, toToken);
      if (c.c.Value is null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._TO_, this, default(RObjectType)))
      {
        MλFailed(c.c.Value);
        goto L2;
      }
      MλMatched(c.c.Value);
      toToken = c.c.Value;
      if (!c.c.MoveNext()) goto L2;
      c.c.Save();
      // Bit 0 gives the target one retry: a token that is not CALLER is tested once more as CLIENT
      // at L1.
      flags &= ~(1u << 0);
      if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._CALLER, this, default(RObjectType)))
      {
        MλFailed(c.c.Value);
        goto L1;
      }
      MλMatched(c.c.Value);
    L0:
      returnTarget = c.c.Value;
      goto L5;
    L1:
      if ((flags & (1 << 0)) == 0)
      {
        flags |= (1 << 0);
        if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._CLIENT, this, default(RObjectType)))
        {
          MλMatched(c.c.Value);
          goto L0;
        }
        MλFailed(c.c.Value);
      }
      c.c.Rollback();
    // Neither target matched: this drops the Save made after TO, so the Restore in L2 reaches the
    // point after RETURN.
    L2:
      if ((flags & (1 << 1)) == 0)
      {
        flags |= (1 << 1);
        c.c.Restore();
        returnTarget = saved.tk;
        toToken = saved.tkto;
        goto L5;
      }
      c.c.Rollback();
    L3:
      c.c.Reset(root);
      goto L7;
    L4:
      if ((flags & (1 << 1)) != 0)
      {
        c.c.Rollback();
        goto L3;
      }
      c.c.Restore();
      c.c.Restore();
      goto L1;
    L5:
      c.c.SyncParent();
      return CreateWithReturn(withToken, returnToken, toToken, returnTarget);
    L7:
      return base.CursorReturnability(in s);
    }
  }
}
