/*
 * Replaces an Oracle q-quoted string literal with a national string literal. Its text comes from
 * LiteralEmitterUtils.FixQStringLiteral applied to the literal's raw text, and the result matches
 * the delegate's declared SqlLiteralExpr output.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow 
{
   [Export("Ora->Snow", typeof(IExtensibleAstDelegate)),]
  public class OraQStringLiteralExprReplacer : OraSingleReplaceAstDelegate<OraQStringLiteralExpr, SqlLiteralExpr, OraToSnowContext>
  {
    protected override SqlLiteralExpr NewNode(OraQStringLiteralExpr node, OraToSnowContext ctx)
    {
      var stringWithSnowflakeEscapeColon = LiteralEmitterUtils.FixQStringLiteral(node.LiteralValue.Text);
      return SqlEmit.Instance.LiteralExpr(
         SqlEmit.Instance.NlString(stringWithSnowflakeEscapeColon)); 
    }
  }
}
