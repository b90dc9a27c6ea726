/*
 * Turns one WHEN branch of a CASE expression into a JavaScript && of its first two transformed
 * children. The default value uses placeholder expressions on both sides.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Delegates;

namespace Miberia.Snow.OraToSnow.Procedure
{
    [Export("Ora->Js", typeof(IExtensibleAstDelegate))]
    public class OraCaseWhenExprTransformer : OraBaseTransformAstDelegate<SqlCaseWhen, OraToJsContext>
    {
        protected override ICompound DefaultValue => Js.And(JSDefaults.DefaultExpression, JSDefaults.DefaultExpression);

        protected override bool Transform(SqlCaseWhen node, ref PostfixResult postfixResult, OraToJsContext context,
            out ICompound result)
        {
            // Expects at least two child results, both JSExpr. Fewer results throw on indexing,
            // and other types throw on the cast.
            var left = (JSExpr)postfixResult[0];
            var right = (JSExpr)postfixResult[1];

            result = Js.And(left, right);
            return true;
        }
    }
}
