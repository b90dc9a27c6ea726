/*
 * Recognises NULL_HANDLING ( string-literal ) at the head of a token fragment and builds a
 * TdNullHandling node from the keyword, both parentheses and the literal. The four tokens are
 * checked in strict order, each after one MoveNext, and every outcome is reported to MλMatched or
 * MλFailed. Control reaches SyncParent and CreateNullHandling only through the jump taken after
 * the closing parenthesis matches. Every other path falls through to the rewind and returns null.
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
    protected virtual TdNullHandling NullHandling(in Fragment<Token> s) {
      CursorForFragment<Token> c = default;
      var m = 0;
      Token t = null; Token k = null; Token p = null; Token r = null;

      // m keeps the starting root index that the failure path rewinds to.
      if(s.MλAlloc(ref c)) {
        m = c.c.RootIndex;

        if(c.c.MoveNext()) {
          if(c.c.Value == null || !c.c.Value.MλMatch(Tokens._NULL_HANDLING , this))
            MλFailed(c.c.Value);
          else {
            MλMatched(c.c.Value);
            t = c.c.Value;

            if(c.c.MoveNext()) {
              if(c.c.Value == null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR , this))
                MλFailed(c.c.Value);
              else {
                MλMatched(c.c.Value);
                k = c.c.Value;

                if(c.c.MoveNext()) {
                  if(c.c.Value == null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._STRINGCON , this))
                    MλFailed(c.c.Value);
                  else {
                    MλMatched(c.c.Value);
                    p = c.c.Value;

                    if(c.c.MoveNext()) {
                      if(c.c.Value == null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR , this))
                        MλFailed(c.c.Value);
                      else {
                        MλMatched(c.c.Value);
                        r = c.c.Value;
                        goto v20t;
                      }
                    }
                  }
                }
              }
            }
          }
        }
      }

      // NULL_HANDLING ( 'x' with no further token ends here, because MoveNext finds nothing.
      c.c.Reset(m);
      goto j5a;
v20t:
      c.c.SyncParent();

      return CreateNullHandling(t, k, p, r);
j5a:

      return null;
    }
  }
}
