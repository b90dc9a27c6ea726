/*
 * Rewrites IS NULL and IS NOT NULL as calls to an IS_NULL helper. The helper's generator is
 * registered with the helpers manager so that its definition is emitted alongside the code.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Zenletia.Common.AST;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow;

[Export("Ora->Js", typeof(IExtensibleAstDelegate))]
public class OraNullPredicateTransformer : OraBaseTransformAstDelegate<SqlNullPredicate, OraToJsContext>
{
    public override PriorityLevel SCPriority
    {
        get { return PriorityLevel.Low; }
    }

    protected override ICompound DefaultValue => JSDefaults.DefaultExpression;

    protected override bool Transform(SqlNullPredicate node, ref PostfixResult postfixResult, OraToJsContext context, out ICompound result)
    {
        context.HelpersManager.AddHelperGenerator("IS_NULL", OraToJsProcedureUtils.EmitIsNullHelper);

        var arg = (JSExpr)postfixResult[0];

        // Only an IsNotNull option whose Not token is present counts as negated. For example, x IS
        // NOT NULL gives !IS_NULL(x), and anything else gives IS_NULL(x).
        var isNotNullPredicate = node.NullPredicateOption is SqlNullPredicateIsNotNull { Not.HasValue: true };

        var isNullCall = Js.Call(
            Js.SingleAccess((JSIdent)"IS_NULL"),
            Js.ArgList(arg));

        result = !isNotNullPredicate ? isNullCall : Js.Not(isNullCall);
        context.SaveInterpolatedExpressionDecoration(node, result);
        return true;
    }
}
