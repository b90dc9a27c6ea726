/*
 * Replaces each row-number pseudo-expression handled here with a call to seq8() plus 1. This makes
 * the numbering one higher than that function's values.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraRowNumExprReplacer : OraSingleReplaceAstDelegate<OraRowNumExpr, SqlExpr, OraToSnowContext>
    {
        private const string Seq8 = "seq8";

        protected override SqlExpr NewNode(OraRowNumExpr node, OraToSnowContext ctx)
        {
            var function = Sql.FunctionExpr(Sql.SingleNameExpr(Sql.Ident(Seq8)));
            return Sql.Plus(function, Sql.LiteralExpr(1));
        }
    }
}
