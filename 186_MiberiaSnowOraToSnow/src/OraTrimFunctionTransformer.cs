/*
 * Replaces every TRIM function node reaching this delegate in the Ora->Js pass with the first
 * element that OraExecHelperGenerator builds for it. It saves the interpolated-expression
 * decoration tying the node to that result. It always reports success.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Js", typeof(IExtensibleAstDelegate))]
    public class OraTrimFunctionTransformer : OraBaseTransformAstDelegate<SqlTrimFunction, OraToJsContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

        protected override Zenletia.Common.AST.ICompound DefaultValue => JSDefaults.DefaultExpression;

        protected override bool Transform(SqlTrimFunction node, ref PostfixResult postfixResult, OraToJsContext context, out Zenletia.Common.AST.ICompound result)
        {
            result = OraExecHelperGenerator.Instance.GetExecFirstElement(node, context);
            context.SaveInterpolatedExpressionDecoration(node, result);
            return true;
        }
    }
}
