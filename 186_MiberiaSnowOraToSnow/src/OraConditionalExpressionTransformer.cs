/*
 * Exposes an Oracle conditional expression as the JavaScript result already produced for it, and
 * records that result on the context against the source node. It is exported through MEF under the
 * contract name "Ora->Js" as an IExtensibleAstDelegate.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Delegates;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Js", typeof(IExtensibleAstDelegate))]
    public class OraConditionalExpressionTransformer : OraBaseTransformAstDelegate<OraConditionalExpression, OraToJsContext>
    {
        protected override ICompound DefaultValue => JSDefaults.DefaultCondition;

        protected override bool Transform(OraConditionalExpression node, ref PostfixResult postfixResult, OraToJsContext context, out ICompound result)
        {
            // The first entry of postfixResult is used unchanged, so no new JavaScript node is
            // built here.
            result = postfixResult[0];
            // The same object returned as the result is also saved on the context, keyed by this
            // node.
            context.SaveInterpolatedExpressionDecoration(node, result);
            return true;
        }
    }
}
