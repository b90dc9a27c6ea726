/*
 * Maps every condition-handler value node to a JavaScript default label. The node itself and the
 * entries of postfixResult are ignored, and DefaultValue yields the same label.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.Delegates;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow.Procedure.ExceptionHandler;

[Export("Ora->Js", typeof(IExtensibleAstDelegate))]
public class OraExceptionOthersTransformer : OraBaseTransformAstDelegate<SqlConditionHandlerValue, OraToJsContext>
{
    protected override ICompound DefaultValue => Js.DefaultCase();

    protected override bool Transform(SqlConditionHandlerValue node, ref PostfixResult postfixResult, OraToJsContext context, out ICompound result)
    {
        result = Js.DefaultCase();
        return true;
    }
}
