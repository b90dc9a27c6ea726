/*
 * Records each raise-application-error call found while a raise-message scope is open, so the
 * scope can later assign all of them one message variable.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow;
using Miberia.Snow.OraToSnow.Procedure.ExceptionHandler;

namespace Miberia.Snow.OraToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class OraRaiseMessageCallPreProcess
    : BaseSearchAstDelegate<OraPlProcedureCall, OraPreprocessContext>
{
    protected override bool IsApplicable(OraPlProcedureCall node, OraPreprocessContext ctx)
    {
        // With no open scope the call is ignored, and only calls recognized as
        // raise-application-error count.
        return ctx.RaiseMessageScopes.Count > 0 && OraRaiseApplicationErrorUtils.IsRaiseApplicationError(node);
    }

    protected override void EnterNodeLogic(OraPlProcedureCall node, OraPreprocessContext ctx)
    {
        // The call goes to the innermost open scope, the one at the top of the stack.
        ctx.RaiseMessageScopes.Peek().Raises.Add(node);
    }
}
