/*
 * Parses the right-hand side of a MEETS comparison against the already parsed left operand l: an
 * optional ^ or NOT prefix, the MEETS keyword and a UnaryExpression. The prefixed forms are tried
 * first. If they fail, the match is retried from the saved position with no prefix. The node is
 * built from l, the prefix token or null, MEETS and the operand.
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
    protected virtual SqlExpr MeetsExpression(SqlExpr l , in Fragment<Token> s) {
      CursorForFragment<Token> c = default;
      // Bit 1 is set once the NOT alternative has been tried, and bit 2 once the no-prefix attempt
      // has started. With bit 2 set, a failure gives up.
      uint x = 0;
      var m = 0;
      Token o = null , t = null; Token p = null; SqlExpr r = null; SqlExpr q = null;

      if(!s.MλAlloc(ref c))
        goto Hfl;

      m = c.c.RootIndex;
      c.c.Save();

      if(!c.c.MoveNext()) {
        c.c.Restore();
        x |= 2u;
        goto Hnx;
      }

      x &= ~2u;

      t = o;
      x &= ~1u;

      if(c.c.Value == null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._CIRCUMFLEX , this)) {
        MλFailed(c.c.Value);
        goto Hbr;
      }

      MλMatched(c.c.Value);

Hsjr:;
      o = c.c.Value;
Hnx:;

      if(c.c.MoveNext()) {
        if(c.c.Value == null || !c.c.Value.MλMatch(Tokens._MEETS , this)) {
          MλFailed(c.c.Value);
        }
        else {
          MλMatched(c.c.Value);
          p = c.c.Value;

          c.c.Save();

          var f50 = c.c.CreateFragment();

          r = UnaryExpression(ref f50);

          if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(r)) {
            c.c.Rollback();
          }
          else {
            c.c.Sync();
            c.c.Commit();
            q = r;
            goto Huo;
          }
        }
      }

Hfl:;
      if((x & 2u) != 0) {
        c.c.Rollback();
        goto Ht;
      }
      c.c.Restore();
Hbr:;

      if((x & 1u) == 0) {
        x |= 1u;

        if(c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._NOT , this)) {
          MλMatched(c.c.Value);
          goto Hsjr;
        }
        else
          MλFailed(c.c.Value);
      }

      if((x & 2u) == 0) {
        x |= 2u;
        c.c.Restore();
        // t holds the null o saved earlier, so the input MEETS x yields a node with no prefix
        // token.
        o = t;
        goto Hnx;
      }

      c.c.Rollback();

Ht:;
      c.c.Reset(m);
      goto Hbh;
Huo:;
      c.c.SyncParent();

      return CreateMeetsExpression(l , o , p , q);
Hbh:;

      return null;
    }
  }
}
