/*
 * Parses a qualified name followed by a parenthesised list of one or more comma-separated string
 * literals, and builds an SqlFunctionExpr through CreateIdentifierStringlist. QualifiedNameExpr
 * parses the name inside a saved cursor scope. A loop then gathers the literals and commas into r
 * and p, matching one comma-literal pair per pass. A pair that fails part-way is trimmed from the
 * lists and its tokens rolled back before the closing parenthesis is matched. Any failure rewinds
 * to the entry root index and returns null.
 */
using System;
using System.Collections.Generic;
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
    protected virtual SqlFunctionExpr IdentifierStringlist(in Fragment<Token> s) {
      CursorForFragment<Token> c = default;
      var m = 0;
      SqlExpr d = null; SqlExpr l = null; Token t = null; IList<Token> r = null; IList<Token> p = null; Token o = null;
      ay<int , int> n = null;

      if(s.MλAlloc(ref c)) {
        m = c.c.RootIndex;
        c.c.Save();

        var f49 = c.c.CreateFragment();

        d = QualifiedNameExpr(ref f49);

        if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(d)) {
          c.c.Rollback();
        }
        else {
          c.c.Sync();
          c.c.Commit();
          l = d;

          if(c.c.MoveNext()) {
            if(c.c.Value == null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR , this))
              MλFailed(c.c.Value);
            else {
              MλMatched(c.c.Value);
              t = c.c.Value;

              if(c.c.MoveNext()) {
                if(c.c.Value == null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._STRINGCON , this))
                  MλFailed(c.c.Value);
                else {
                  MλMatched(c.c.Value);
                  Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref r, c.c.Value);

                  while(true) {
                    c.c.Save();

                    if(!c.c.MoveNext())
                      goto Repeat_end_2;

                    // n snapshots the list lengths before this pass adds anything, so a
                    // half-matched pair can be cut off afterwards.
                    n = new ay<int , int>(r == null ? 0 : r.Count , p == null ? 0 : p.Count);

                    if(c.c.Value == null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._COMMA , this)) {
                      MλFailed(c.c.Value);
                      break;
                    }

                    MλMatched(c.c.Value);
                    Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref p, c.c.Value);

                    if(!c.c.MoveNext())
                      break;

                    if(c.c.Value == null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._STRINGCON , this)) {
                      MλFailed(c.c.Value);
                      break;
                    }

                    MλMatched(c.c.Value);
                    Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref r, c.c.Value);
                    c.c.Commit();
                  }

                  // After a failed pass, trimming to n drops a comma that no literal followed. In
                  // ('a', 'b', x), p shrinks from two commas back to one.
                  Zenletia.Matchine.Runtime.MatcherOps.SetLength(r , n.st);
                  Zenletia.Matchine.Runtime.MatcherOps.SetLength(p , n.commas);
Repeat_end_2:;

                  // Both the break and the end-of-tokens exit land here to undo the unfinished
                  // pass. For ('a','b'), the cursor returns to just before ) so the RPAR check
                  // sees it.
                  c.c.Rollback();

                  if(c.c.MoveNext()) {
                    if(c.c.Value == null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR , this))
                      MλFailed(c.c.Value);
                    else {
                      MλMatched(c.c.Value);
                      o = c.c.Value;
                      goto v20t;
                    }
                  }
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

      return CreateIdentifierStringlist(l , t , r , p , o);
j5a:

      return null;
    }
  }
}
