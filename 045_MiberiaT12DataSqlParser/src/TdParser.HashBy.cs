/*
 * Parses HASH BY followed by one or more comma-separated names and builds a TdHashBy node from the
 * two keywords, the names and the commas. The keywords are matched one token at a time. The name
 * list is handed to the base class's Seq helper, which runs Name for each element inside a saved
 * cursor scope. Any failure rewinds the cursor to its entry root index and returns null.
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
    protected virtual TdHashBy HashBy(in Fragment<Token> s) {
      CursorForFragment<Token> c = default;
      var m = 0;
      Token t = null; Token k = null;
      IList<SqlName> r = null; IList<Token> p = null;

      if(s.MλAlloc(ref c)) {
        m = c.c.RootIndex;

        if(c.c.MoveNext()) {
          if(c.c.Value == null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._HASH , this))
            MλFailed(c.c.Value);
          else {
            MλMatched(c.c.Value);
            t = c.c.Value;

            if(c.c.MoveNext()) {
              if(c.c.Value == null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._BY , this))
                MλFailed(c.c.Value);
              else {
                MλMatched(c.c.Value);
                k = c.c.Value;

                c.c.Save();

                var f47 = c.c.CreateFragment();

                // Seq uses Name as the element parser and COMMA as the separator, with 1 to
                // int.MaxValue elements. It fills r with names and p with separators, so HASH BY
                // a, b gives two names and one comma.
                if(!Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail(base.Seq<SqlName , TdParser>(this , ref f47 , (TdParser q , Fragment<Token> s2) => q.Name(ref s2) , Miberia.AnsiSql.Parser.Tokens._COMMA , ref r , ref p , false , 1 , int.MaxValue))) {
                  c.c.Sync();
                  c.c.Commit();
                  goto v20t;
                }
                else {
                  c.c.Rollback();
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

      return CreateHashBy(t, k, r, p);
j5a:

      return null;
    }
  }
}
