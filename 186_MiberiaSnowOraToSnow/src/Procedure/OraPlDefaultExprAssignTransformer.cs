/*
 * Wraps the translated expression of a PL/SQL default assignment in a JavaScript variable
 * initializer. This is the JSVarInit shape that the constant declaration transformer reads from
 * its last child.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Delegates;
using Miberia.Ora.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow.Procedure
{
    [Export("Ora->Js", typeof(IExtensibleAstDelegate))]
    public class OraPlDefaultExprAssignTransformer : OraBaseTransformAstDelegate<OraPlDefaultExprAssign, OraToJsContext>
    {
        /// <summary>
        /// The default here is an initializer that reads the identifier ERRORNAME, not a shared
        /// JSDefaults value.
        /// </summary>
        protected override ICompound DefaultValue => Js.VarInit(Js.SingleAccess("ERRORNAME"));

        protected override bool Transform(OraPlDefaultExprAssign node, ref PostfixResult postfixResult, OraToJsContext context,
            out ICompound result)
        {
            var expression = (JSExpr)postfixResult[0];
            result = Js.VarInit(expression);
            return true;
        }
    }
}
