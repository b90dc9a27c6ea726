/*
 * Parses the target of a cursor's FOR clause as an ordered choice: a query expression first, and a
 * plain name only when the query attempt fails. Each attempt runs on a child fragment between a
 * Save and either a Rollback or a Sync plus Commit. Reset(root) rewinds the cursor between
 * attempts, so the name parse starts from the same token as the query parse did. When neither
 * succeeds, the method returns null instead of deferring to the base rule.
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
    protected override SqlCursorSetQueryOrName CursorSetQueryOrName(in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
      var c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
      var root = 0;
      var queryResult = (ISqlQuery)null;
      var query = (ISqlQuery)null;
      var nameResult = (SqlName)null;
      var name = (SqlName)null;
      if (s.MλAlloc(ref c))
      {
        root = c.c.RootIndex;
        c.c.Save();
        {
          var λ = this;
          var fr = c.c.CreateFragment();
          queryResult = λ.QueryExpression(ref fr);
        }
        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(queryResult))
        {
          c.c.Rollback();
        }
        else
        {
          c.c.Sync();
          c.c.Commit();
          query = queryResult;
          goto L0;
        }
      }
      c.c.Reset(root);
      goto L1;
    L0:
      c.c.SyncParent();
      return CreateCursorSetQueryOrName(query);
    L1:
      if (s.MλAlloc(ref c))
      {
        root = c.c.RootIndex;
        c.c.Save();
        {
          var λ = this;
          var fr = c.c.CreateFragment();
          nameResult = λ.Name(ref fr);
        }
        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(nameResult))
        {
          c.c.Rollback();
        }
        else
        {
          c.c.Sync();
          c.c.Commit();
          name = nameResult;
          goto L2;
        }
      }
      c.c.Reset(root);
      goto L3;
    L2:
      c.c.SyncParent();
      return CreateCursorSetQueryOrName(name);
    // Neither alternative matched, and the cursor has already been reset, so nothing is consumed.
    L3:
      return null;
    }
  }
}
