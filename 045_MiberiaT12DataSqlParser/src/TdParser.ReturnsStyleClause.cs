/*
 * Parses RETURNS STYLE followed by a name and builds a TdReturnsStyleClause node from the two
 * keyword tokens and that name. The keywords are matched one token at a time. Name parses the name
 * on a fragment created after a cursor Save, which is then committed with Sync and Commit on
 * success or rolled back on failure. Any failure rewinds to the entry root index and returns null.
 */
using System.Runtime.CompilerServices;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Sql.Parser {
  public partial class TdParser : Miberia.AnsiSql.Parser.SqlParser {
    protected virtual TdReturnsStyleClause ReturnsStyleClause(in Fragment<Token> s) {
      CursorForFragment<Token> c = default;
      var m = 0;
      Token t = null; Token k = null; SqlName r = null; SqlName p = null;

      if(s.MλAlloc(ref c)) {
        m = c.c.RootIndex;

        if(c.c.MoveNext()) {
          if(c.c.Value == null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RETURNS , this))
            MλFailed(c.c.Value);
          else {
            MλMatched(c.c.Value);
            t = c.c.Value;

            if(c.c.MoveNext()) {
              if(c.c.Value == null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._STYLE , this))
                MλFailed(c.c.Value);
              else {
                MλMatched(c.c.Value);
                k = c.c.Value;

                c.c.Save();

                var f48 = c.c.CreateFragment();

                r = Name(ref f48);

                if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(r)) {
                  c.c.Rollback();
                }
                else {
                  c.c.Sync();
                  c.c.Commit();
                  // p receives the name only after it passes the fail test, and p is what
                  // CreateReturnsStyleClause gets.
                  p = r;
                  goto v20t;
                }
              }
            }
          }
        }
      }

      c.c.Reset(m);
      goto j5a;
v20t:
      c.c.SyncParent();

      return CreateReturnsStyleClause(t, k, p);
j5a:

      return null;
    }
  }
}
